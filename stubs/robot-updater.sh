#!/bin/sh
# Stand-in for the robot updater program (the robot's firmware updater, not here): it says it started.
echo "Robot updater started"
